<?xml version="1.0" encoding="utf-8"?>
<!--
	Copies the DocBook book as it is, marked as DocBook 5.0. With a trial license every topic
	(the preface, each part's introduction and each refentry) ends with the trial notice.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns="http://docbook.org/ns/docbook" xmlns:d="http://docbook.org/ns/docbook" exclude-result-prefixes="d">

	<xsl:output method="xml" indent="no" encoding="utf-8"/>

	<!-- trial or full -->
	<xsl:param name="license" select="'trial'"/>

	<xsl:template match="@* | node()">
		<xsl:copy><xsl:apply-templates select="@* | node()"/></xsl:copy>
	</xsl:template>

	<xsl:template match="d:book">
		<xsl:copy><xsl:attribute name="version">5.0</xsl:attribute><xsl:apply-templates select="@* | node()"/></xsl:copy>
	</xsl:template>

	<xsl:template match="d:preface | d:partintro | d:refentry">
		<xsl:copy>
			<xsl:apply-templates select="@* | node()"/>
			<xsl:if test="$license = 'trial'">
				<xsl:variable name="section">
					<xsl:choose>
						<xsl:when test="self::d:refentry">refsection</xsl:when>
						<xsl:otherwise>simplesect</xsl:otherwise>
					</xsl:choose>
				</xsl:variable>
				<xsl:element name="{$section}" namespace="http://docbook.org/ns/docbook">
					<xsl:attribute name="role">trialNotice</xsl:attribute>
					<title>Notice</title>
					<para>This document was created with the trial version of TechWriter.  This notice is removed once a valid license is purchased.  Visit www.vendor.example for purchase options.</para>
				</xsl:element>
			</xsl:if>
		</xsl:copy>
	</xsl:template>
</xsl:stylesheet>
